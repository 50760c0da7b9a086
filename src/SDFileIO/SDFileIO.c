int SDFileIO_placeholder;
